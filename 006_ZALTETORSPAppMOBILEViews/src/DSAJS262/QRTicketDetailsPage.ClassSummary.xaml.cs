namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262;

using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

/// <summary>
/// ＱＲ受診券詳細画面
/// </summary>
public partial class QRTicketDetailsPage : ContentPageBase
{
}
