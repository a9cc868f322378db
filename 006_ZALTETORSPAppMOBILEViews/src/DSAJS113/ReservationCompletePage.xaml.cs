using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS113;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReservationCompletePage : ContentPageBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ReservationCompletePage()
    {
        InitializeComponent();
    }
}
