using ZALTETOR.SPApp.MOBILE.ViewModels.DSAJS113;
using ZALTETOR.SPApp.MOBILE.Views.DSAJS100;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS113;

/// <summary>
/// 予約完了画面画面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReservationCompletePage : ContentPageBase
{
}
